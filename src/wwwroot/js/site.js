// Asks a yes/no question in a Bootstrap modal. Resolves true for Yes, false for No or when dismissed.
function twConfirm(message) {
    if (typeof bootstrap === 'undefined') {
        return Promise.resolve(window.confirm(message));
    }

    return new Promise(function (resolve) {
        const element = document.createElement('div');
        element.className = 'modal fade';
        element.tabIndex = -1;
        element.innerHTML =
            '<div class="modal-dialog modal-dialog-centered"><div class="modal-content">' +
            '<div class="modal-body" style="white-space: pre-line;"></div>' +
            '<div class="modal-footer">' +
            '<button type="button" class="btn btn-secondary" data-tw-answer="no">No</button>' +
            '<button type="button" class="btn btn-primary" data-tw-answer="yes">Yes</button>' +
            '</div></div></div>';
        element.querySelector('.modal-body').textContent = message;
        document.body.appendChild(element);

        const modal = new bootstrap.Modal(element);
        let answer = false;

        element.querySelector('[data-tw-answer="yes"]').addEventListener('click', function () {
            answer = true;
            modal.hide();
        });
        element.querySelector('[data-tw-answer="no"]').addEventListener('click', function () {
            modal.hide();
        });
        element.addEventListener('hidden.bs.modal', function () {
            modal.dispose();
            element.remove();
            resolve(answer);
        });

        modal.show();
    });
}

// Links marked data-tw-confirm are followed only after a Yes. Buttons marked data-tw-confirm and
// data-tw-post (see TwConfirmActionHelper) post a small form with RedirectUrl after a Yes.
document.addEventListener('click', async function (event) {
    const element = event.target instanceof Element
        ? event.target.closest('a[data-tw-confirm], button[data-tw-confirm][data-tw-post]')
        : null;
    if (!element) {
        return;
    }

    event.preventDefault();
    if (!(await twConfirm(element.dataset.twConfirm))) {
        return;
    }

    if (element.tagName === 'A') {
        location.href = element.href;
        return;
    }

    const form = document.createElement('form');
    form.method = 'post';
    form.action = element.dataset.twPost;
    const redirect = document.createElement('input');
    redirect.type = 'hidden';
    redirect.name = 'RedirectUrl';
    redirect.value = element.dataset.twRedirect || '';
    form.appendChild(redirect);
    document.body.appendChild(form);
    form.submit();
}, true);

// Forms marked data-tw-confirm are submitted only after a Yes (form.submit() does not raise this event again).
document.addEventListener('submit', async function (event) {
    const form = event.target;
    if (!(form instanceof HTMLFormElement) || !form.hasAttribute('data-tw-confirm')) {
        return;
    }

    event.preventDefault();
    if (await twConfirm(form.dataset.twConfirm)) {
        form.submit();
    }
}, true);
